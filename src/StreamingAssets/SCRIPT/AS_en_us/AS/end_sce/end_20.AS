Ending 20
end()
