Ending 05
end()
