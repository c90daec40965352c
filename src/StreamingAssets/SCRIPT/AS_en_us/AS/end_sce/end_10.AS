Ending 10
end()
